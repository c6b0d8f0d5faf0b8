// A local stand-in for Firebase Auth and the database: it keeps accounts and
// characters in this browser's localStorage. This is NOT Firebase - nothing
// leaves the browser, and the passwords are stored in plain text.
(function () {
    'use strict';

    const ACCOUNTS = 'wfrpLocal.accounts';       // { email: { uid, password } }
    const SESSION = 'wfrpLocal.session';         // uid of the signed-in account
    const GOOGLE = 'wfrpLocal.googleUid';        // uid of the local "Google" account
    const CHARACTERS = 'wfrpLocal.characters.';  // + uid -> { id: character }

    let dotNetHelper = null;

    function read(key, fallback) {
        const text = localStorage.getItem(key);
        return text === null ? fallback : JSON.parse(text);
    }

    function write(key, value) {
        localStorage.setItem(key, JSON.stringify(value));
    }

    function newId(prefix) {
        return prefix + Date.now().toString(36) + Math.random().toString(36).slice(2, 10);
    }

    function currentUid() {
        return localStorage.getItem(SESSION);
    }

    // Call back into the page as Firebase's auth listener would. Deferred so that
    // .NET is not re-entered while it is still waiting for this call; rejections
    // (pages without a Login/Logout method, disposed references) are swallowed.
    function notify(...args) {
        const ref = dotNetHelper;
        if (!ref) return;
        setTimeout(() => {
            try {
                Promise.resolve(ref.invokeMethodAsync(...args)).catch(() => { });
            } catch (e) { }
        }, 0);
    }

    function signIn(uid) {
        localStorage.setItem(SESSION, uid);
        notify('Login', uid);
        return { uid: uid };
    }

    function normaliseEmail(email) {
        return typeof email === 'string' ? email.trim().toLowerCase() : '';
    }

    // Accounts

    window.firebaseSetDotNetHelper = function (ref) {
        dotNetHelper = ref;
    };

    window.firebaseEmailSignup = function (email, password) {
        email = normaliseEmail(email);
        const accounts = read(ACCOUNTS, {});
        if (!email || !password || accounts[email]) return null;
        const uid = newId('u');
        accounts[email] = { uid: uid, password: password };
        write(ACCOUNTS, accounts);
        return signIn(uid);
    };

    window.firebaseEmailSignIn = function (email, password) {
        const account = read(ACCOUNTS, {})[normaliseEmail(email)];
        if (!account || account.password !== password) return null;
        return signIn(account.uid);
    };

    window.firebaseGooglePopupLogin = function () {
        let uid = localStorage.getItem(GOOGLE);
        if (!uid) {
            uid = newId('g');
            localStorage.setItem(GOOGLE, uid);
        }
        return signIn(uid);
    };

    window.firebaseGetUid = function () {
        return currentUid();
    };

    window.firebaseLogout = function () {
        if (currentUid() === null) return;
        localStorage.removeItem(SESSION);
        notify('Logout');
    };

    // Characters of the signed-in account

    function loadCharacters(uid) {
        return read(CHARACTERS + uid, {});
    }

    function saveCharacters(uid, characters) {
        write(CHARACTERS + uid, characters);
    }

    window.firebasePushNewCharacter = function (json) {
        const uid = currentUid();
        if (!uid) return null;
        const characters = loadCharacters(uid);
        let id;
        do { id = newId('c'); } while (characters[id]);
        characters[id] = JSON.parse(json);
        saveCharacters(uid, characters);
        return id;
    };

    window.firebaseUpdateCharacter = function (id, json) {
        const uid = currentUid();
        if (!uid) return;
        const characters = loadCharacters(uid);
        characters[id] = JSON.parse(json);
        saveCharacters(uid, characters);
    };

    window.firebaseGetCharacterPreviews = function () {
        const uid = currentUid();
        if (!uid) return [];
        const characters = loadCharacters(uid);
        return Object.keys(characters).map(id => [id, characters[id].FullName]);
    };

    window.firebaseGetCharacter = function (id) {
        const uid = currentUid();
        if (!uid) return null;
        const character = loadCharacters(uid)[id];
        return character ? JSON.stringify(character) : null;
    };

    // Patches: load the character, change it, store it back.

    function patch(id, change) {
        const uid = currentUid();
        if (!uid) return;
        const characters = loadCharacters(uid);
        const character = characters[id];
        if (!character) return;
        change(character);
        saveCharacters(uid, characters);
    }

    function list(character, key) {
        if (!Array.isArray(character[key])) character[key] = [];
        return character[key];
    }

    function append(key) {
        return (id, json) => patch(id, c => { list(c, key).push(JSON.parse(json)); });
    }

    function mergeInto(key, matches) {
        return (id, json) => patch(id, c => {
            const element = list(c, key).find(matches);
            if (element) Object.assign(element, JSON.parse(json));
        });
    }

    function sameSpecialisation(a, b) {
        return (a == null ? '' : a) === (b == null ? '' : b);
    }

    window.firebaseUpdateField = function (id, json) {
        patch(id, c => { Object.assign(c, JSON.parse(json)); });
    };

    window.firebaseUpdateSkillField = function (id, name, specialisation, json) {
        mergeInto('Skills', s => s && s.Name === name && sameSpecialisation(s.Specialisation, specialisation))(id, json);
    };

    window.firebaseAddSkill = append('Skills');

    window.firebaseUpdateTalentField = function (id, name, json) {
        mergeInto('Talents', t => t && t.Name === name)(id, json);
    };

    window.firebaseAddTalent = append('Talents');

    window.firebaseAddEffect = append('Effects');

    window.firebaseUpdateEffect = function (id, json) {
        patch(id, c => {
            const effect = JSON.parse(json);
            const effects = list(c, 'Effects');
            const i = effects.findIndex(e => e && e.Id === effect.Id);
            if (i >= 0) effects[i] = effect;
        });
    };

    window.firebaseRemoveEffect = function (id, effectId) {
        patch(id, c => {
            const effects = list(c, 'Effects'), i = effects.findIndex(e => e && e.Id === effectId);
            if (i >= 0) effects.splice(i, 1);
        });
    };

    window.firebaseAddTrapping = append('Trappings');

    window.firebaseUpdateTrappingField = function (id, trappingId, json) {
        mergeInto('Trappings', t => t && t.Id === trappingId)(id, json);
    };

    window.firebaseUpdateTrappingPosition = function (id, trappingId, containedIn, index) {
        patch(id, c => {
            const trapping = list(c, 'Trappings').find(t => t && t.Id === trappingId);
            if (trapping) {
                trapping.ContainedIn = containedIn;
                trapping.IndexInContainer = index;
            }
        });
    };

    window.firebaseUpdateCharacteristicField = function (id, shortName, json) {
        mergeInto('Characteristics', ch => ch && ch.ShortName === shortName)(id, json);
    };

    window.firebaseAddMemorizedSpell = append('MemorizedSpells');

    window.firebaseAddCareer = function (id, index, json) {
        patch(id, c => { list(c, 'CareerPath')[index] = JSON.parse(json); });
    };

    window.firebaseUpdateCareerField = function (id, index, json) {
        mergeInto('CareerPath', career => career && career.index === index)(id, json);
    };

    window.firebaseAddManifestedPrayer = append('ManifestedPrayers');
})();
